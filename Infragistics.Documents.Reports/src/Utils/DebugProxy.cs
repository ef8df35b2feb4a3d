/*
 * Passes failure messages to Debug.Fail, which has effect only in DEBUG builds.
 */
using System.Diagnostics;

namespace Infragistics.Documents.Reports.Utils
{
	using System.Security;

	internal class DebugProxy
	{
		internal static void Fail(string message)
		{
			Debug.Fail(message);
		}
	}
}
